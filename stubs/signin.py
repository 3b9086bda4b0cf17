#!/usr/bin/env python3
"""Stand-in for the sign-in service that issues users' bearer tokens.

`python3 stubs/signin.py Seller.Q1 Seller.Q2` prints an HS256 JWT for a test user with those role
claims, signed with Jwt:Key and carrying Jwt:Issuer and Jwt:Audience of src/appsettings.json,
valid for an hour.
"""
import base64
import hashlib
import hmac
import json
import os
import sys
import time

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
with open(os.path.join(ROOT, "src", "appsettings.json"), encoding="utf-8") as file:
    jwt = json.load(file)["Jwt"]


def part(data):
    raw = data if isinstance(data, bytes) else json.dumps(data).encode("utf-8")
    return base64.urlsafe_b64encode(raw).rstrip(b"=").decode("ascii")


now = int(time.time())
claims = {"sub": "test-seller", "name": "Test Seller", "role": sys.argv[1:], "iss": jwt["Issuer"],
          "aud": jwt["Audience"], "nbf": now, "iat": now, "exp": now + 3600}
signed = part({"alg": "HS256", "typ": "JWT"}) + "." + part(claims)
signature = hmac.new(jwt["Key"].encode("utf-8"), signed.encode("ascii"), hashlib.sha256).digest()
print(signed + "." + part(signature))
